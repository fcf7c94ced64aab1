/*
 * Turns a run of 64-byte config blocks into typed records for one port of data: two header blocks,
 * then data blocks holding class/instance/attribute records. TryParse reads the headers, works out
 * from the first header's block count how many data blocks follow, and passes them to a byte-level
 * state machine that reports each record through a callback. The constructor sorts the resulting
 * pieces by location, and the lookup methods binary-search that order and then walk to
 * neighbouring pieces to handle repeated locations. The set parser calls TryParse again and again
 * with one shared block index to read several ports back to back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Config
{
    /// <summary>
    /// Holds the parsed binary configuration data of a <see cref="IDpi"/> spanning one or more config blocks for one port of data.
    /// </summary>
    public sealed class DpiConfigParsedData
    {
        /// <summary>
        /// States of the record parser, in the order the fields appear in a block: class byte,
        /// two-byte instance, attribute byte, size byte, data bytes. Complete sits between records
        /// and decides whether the next byte starts a new record or gives another size for the next
        /// instance.
        /// </summary>
        private enum DataBlockSection
        {
            Class,
            Instance,
            Attribute,
            SizeOfData,
            Data,
            Complete
        }

        public DpiConfigHeaderBlockOne HeaderBlock1 { get; private set; }

        public DpiConfigHeaderBlockTwo HeaderBlock2 { get; private set; }

        /// <summary>
        /// Gets the config data proper.
        /// </summary>
        /// <value>
        /// The config data.
        /// </value>
        public ReadOnlyCollection<DpiConfigDataPiece> ConfigData { get; private set; }

        public DpiConfigParsedData(DpiConfigHeaderBlockOne headerBlock1, DpiConfigHeaderBlockTwo headerBlock2, IEnumerable<DpiConfigDataPiece> configData)
        {
            HeaderBlock1 = headerBlock1;
            HeaderBlock2 = headerBlock2;

            var l = new List<DpiConfigDataPiece>(configData);
            // Sorting by location is what the binary searches in Contains, TryGetDataPiece,
            // GetAllDataPieces and GetAllNormalData depend on, so pieces may be passed in any
            // order.
            l.MergeSort((x, y) => x.Location.CompareTo(y.Location));

            ConfigData = new ReadOnlyCollection<DpiConfigDataPiece>(l);
        }

        /// <summary>
        /// Creates an empty <see cref="DpiConfigParsedData"/>, suitable for "clearing" a Module's configuration correctly
        /// </summary>
        /// <param name="module"></param>
        /// <returns></returns>
        public static DpiConfigParsedData CreateEmpty(IDpiModule module)
        {
            // Header one carries this module's ID, series number and rating code, with an empty
            // GUID and empty text.
            var h1 = new DpiConfigHeaderBlockOne(0, module.ModuleId, module.DeviceInfo.SeriesNumber.Data.Value, 1, module.RatingTable.RatingManagement.Data.Value.RatingCode, Guid.Empty, string.Empty);
            // For a virtual device the source type is VirtualData and the host fields come from
            // the node's primary module; otherwise it is RealData with DpiId.EmptyABId and series
            // 0.
            var h2 = new DpiConfigHeaderBlockTwo(string.Empty, module.IsVirtualDevice ? DpiConfigSourceType.VirtualData : DpiConfigSourceType.RealData, module.PortNumber, 1, module.IsVirtualDevice ? module.Node.PrimaryModule.ModuleId : DpiId.EmptyABId, module.IsVirtualDevice ? module.Node.PrimaryModule.DeviceInfo.SeriesNumber.Data.Value : (byte)0, string.Empty);
            // No data pieces, so the result describes the module with nothing configured.
            return new DpiConfigParsedData(h1, h2, Enumerable.Empty<DpiConfigDataPiece>());
        }

        /// <summary>
        /// Get the Module Identification associated with this data set 
        /// </summary>
        public Response<DpiId> GetId()
        {
            // Only single-port source types carry an ID of their own; node-load data and any other
            // type get a failed response.
            switch (HeaderBlock2.SourceType)
            {
                case DpiConfigSourceType.OriginalFormat:
                case DpiConfigSourceType.RealData:
                    return new Response<DpiId>(HeaderBlock1.DeviceId, DateTime.UtcNow);

                case DpiConfigSourceType.VirtualData:
                    // Virtual data is identified by the device ID together with the host ID from
                    // header two.
                    return new Response<DpiId>(new DpiSiId(HeaderBlock1.DeviceId, HeaderBlock2.HostId), DateTime.UtcNow);

                default:
                    return new Response<DpiId>(new Result("cannot get ID except for single port of data", string.Empty, Properties.Resources.IncorrectConfigType_Message));
            }
        }

        /// <summary>
        /// Parses one port's worth starting at index_Block and on success leaves index_Block on the
        /// first block after it, so the caller can go on to the next port. With parseHeaderOnly the
        /// data blocks are skipped but still counted. isPartialRead accepts fewer data blocks than
        /// the header announces.
        /// </summary>
        internal static Response<DpiConfigParsedData> TryParse(DpiConfigBlockData blocks, bool parseHeaderOnly, ref int index_Block, bool isPartialRead)
        {
            DpiConfigHeaderBlockOne header1;
            DpiConfigHeaderBlockTwo header2;
            var res = TryParseHeaderBlocks(blocks.Blocks, index_Block, out header1, out header2);
            if (!res.IsSuccess())
            {
                return new Response<DpiConfigParsedData>(res);
            }
            // Moved here, before the checks below, so after a later failure the caller's index has
            // already advanced; the set parser returns on any failure.
            index_Block += 2;
            // A node-load header is not followed by data blocks of its own, so only the two header
            // blocks are consumed.
            if (header2.SourceType == DpiConfigSourceType.NodeLoadData)
            {
                // no more data
                return new Response<DpiConfigParsedData>(new DpiConfigParsedData(header1, header2, new List<DpiConfigDataPiece>()), DateTime.UtcNow);
            }
            // The header's block count includes both header blocks. Example: NumberOfBlocks 5 read
            // at index 0 leaves index 2 with 3 data blocks, and the index ends at 5.
            var numBlocksForData = header1.NumberOfBlocks - 2;
            if (isPartialRead)
            {
                // Clamps to what is present: with that header and only 4 blocks in all, 2 data
                // blocks are parsed and the index ends at 4.
                numBlocksForData = Math.Min(numBlocksForData, blocks.Blocks.Count - index_Block);
            }
            else
            {
                // Without partial read, a message shorter than the header says is an error rather
                // than an out-of-range access.
                if (numBlocksForData + index_Block > blocks.Blocks.Count)
                {
                    return new Response<DpiConfigParsedData>(new Result("too few blocks in message", Properties.Resources.NotEnoughData, Properties.Resources.TooFewConfigBlocks_Message));
                }
            }

            var dataPieces = new List<DpiConfigDataPiece>();

            if (!parseHeaderOnly)
            {
                // Only the id and bytes are kept here; the offset and block are used by
                // TryParseDataPlacement.
                res = TryParseConfigDataBlocks(blocks.Blocks, index_Block, numBlocksForData, (id, n, block, data) => dataPieces.Add(new DpiConfigDataPiece(id, data)));
                if (!res.IsSuccess())
                {
                    return new Response<DpiConfigParsedData>(res);
                }
            }

            // Runs on header-only parses too, so the next port's headers are read from the right
            // block.
            index_Block += numBlocksForData;
            return new Response<DpiConfigParsedData>(new DpiConfigParsedData(header1, header2, dataPieces), DateTime.UtcNow);
        }

        /// <summary>
        /// Treats every block from the first as data, with no header blocks, and returns all
        /// records found. The response carries DateTime.MinValue rather than the current time.
        /// </summary>
        public static Response<List<DpiConfigDataPiece>> TryParseConfigDataBlocks(DpiConfigBlockData blocks)
        {
            var dataPieces = new List<DpiConfigDataPiece>();

            var res = TryParseConfigDataBlocks(blocks.Blocks, 0, blocks.Blocks.Count, (id, n, block, data) => dataPieces.Add(new DpiConfigDataPiece(id, data)));
            if (!res.IsSuccess())
            {
                return new Response<List<DpiConfigDataPiece>>(res);
            }

            return new Response<List<DpiConfigDataPiece>>(dataPieces, DateTime.MinValue);
        }

        /// <summary>
        /// Needs two blocks from startBlock: the first is parsed as header one, the second as
        /// header two. The first failure is returned at once, with the out values holding only what
        /// was set so far.
        /// </summary>
        private static Result TryParseHeaderBlocks(IList<DpiConfigBlock> blocks, int startBlock, out DpiConfigHeaderBlockOne header1, out DpiConfigHeaderBlockTwo header2)
        {
            header1 = null;
            header2 = null;
            if (startBlock + 2 > blocks.Count)
            {
                return new Result("too few blocks - need at least 2 header blocks", Properties.Resources.NotEnoughData, Properties.Resources.TooFewConfigBlocks_Message);
            }
            var res1 = DpiConfigHeaderBlockOne.TryParse(blocks[startBlock]);
            if (!res1.Result.IsSuccess())
            {
                return res1.Result;
            }
            header1 = res1.Data;
            var res2 = DpiConfigHeaderBlockTwo.TryParse(blocks[startBlock + 1]);
            if (!res2.Result.IsSuccess())
            {
                return res2.Result;
            }
            header2 = res2.Data;
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Walks the blocks byte by byte with the DataBlockSection states and calls dataFound with
        /// each record's id, the offset of its data in the block, the block and its bytes.
        /// totalData is one list cleared and refilled for every record, so a callback that keeps
        /// the bytes must take its own copy. Records never span blocks: a field that doesn't fit
        /// ends the pass over that block, and the check after the loop decides.
        /// </summary>
        private static Result TryParseConfigDataBlocks(IList<DpiConfigBlock> blocks, int startBlock, int numberOfBlocks, Action<DpiConfigId, int, DpiConfigBlock, List<byte>> dataFound)
        {
            DpiConfigBlock block = null;
            var totalData = new List<byte>();
            var block_section = DataBlockSection.Class;
            byte classNumber = 0;
            byte attributeNumber = 0;
            byte length = 0;
            // Starts one below the value read because SizeOfData adds one before each record, so
            // the first record gets the instance as read and each further size run gets the next
            // instance.
            int instanceNumber = -1;

            numberOfBlocks += startBlock; // adjust to be absolute, not relative

            int i;
            bool isInFenceMode = false;
            for (int index = startBlock; index < numberOfBlocks; index++)
            {
                block = blocks[index];
                var data = block.Data.ToArray();
                var d_len = data.Length;
                for (i = 0; i < d_len; )
                {
                    switch (block_section)
                    {
                        case DataBlockSection.Class:
                            classNumber = data[i];
                            // A zero class byte ends the block; any bytes after it are ignored.
                            if (classNumber == 0)
                            {
                                block_section = DataBlockSection.Complete;
                                goto continueForLoop;
                            }//IF
                            else
                            {
                                i += 1;
                                block_section = DataBlockSection.Instance;
                            }
                            break;

                        case DataBlockSection.Instance:
                            // The instance needs two bytes; if only one remains, the block ends
                            // while still in Instance, which the check after the loop rejects.
                            if (i + 1 >= d_len)
                            {
                                goto continueForLoop;
                            }
                            // BitConverter reads the two bytes in the machine's byte order.
                            instanceNumber = BitConverter.ToUInt16(data, i) - 1;
                            i += 2;
                            block_section = DataBlockSection.Attribute;
                            break;

                        case DataBlockSection.Attribute:
                            attributeNumber = data[i];
                            i += 1;
                            block_section = DataBlockSection.SizeOfData;
                            break;

                        case DataBlockSection.SizeOfData:
                            length = data[i];
                            // Example: bytes 05 03 00 07 02 AA BB 01 CC 00 give class 5, instance
                            // 3, attribute 7 with data AA BB; Complete then sees the nonzero 01
                            // and reuses it as a size, so the instance becomes 4 and CC is
                            // reported as (5, 4, 7); the final 00 returns to Class.
                            instanceNumber += 1;
                            i += 1;
                            block_section = DataBlockSection.Data;
                            break;

                        case DataBlockSection.Data:
                            // A data run that would pass the end of the block leaves the state at
                            // Data, so the block fails.
                            if ((i + length) > d_len)
                            {
                                goto continueForLoop;
                            }
                            totalData.Clear();
                            for (int j = 0; j < length; j++)
                            {
                                totalData.Add(data[i + j]);
                            } //for () loop
                            i += length;
                            // Class 30, instance 0, attribute 0xfe turns on fence mode, which lets
                            // the last block end in the middle of a record.
                            if ((classNumber == 30) && (instanceNumber == 0) && (attributeNumber == 0xfe))
                            {
                                if (attributeNumber == 0xfe)
                                {
                                    isInFenceMode = true;
                                }
                                else if (attributeNumber == 0xff)
                                {
                                    isInFenceMode = false;
                                }
                            }
                            // i - length is the offset of the record's first data byte within this
                            // block.
                            dataFound(new DpiConfigId(classNumber, (ushort)instanceNumber, attributeNumber), i - length, block, totalData);

                            block_section = DataBlockSection.Complete;
                            break;

                        case DataBlockSection.Complete:
                            // A zero here ends the run of instances; any other byte is left unread
                            // so SizeOfData takes it as the next size.
                            if (data[i] == 0)
                            {
                                // A zero in the very last byte keeps the state at Complete, so the
                                // block still counts as finished.
                                if (i != (data.Length - 1)) // ignore any junk at end of block
                                {
                                    block_section = DataBlockSection.Class;
                                }
                                i++;
                            }
                            else
                            {
                                block_section = DataBlockSection.SizeOfData;
                            }
                            break;

                        default:
                            return new Result("order of information has confused the parser", string.Empty, Properties.Resources.BadConfigBlock_Message);
                    }
                }// for (i...) loop
            continueForLoop:
                ;
                // Ending in any state but Complete means a record was cut off at the block
                // boundary.
                if (block_section != DataBlockSection.Complete)
                {
                    // This is tolerated, and only logged, solely in fence mode and on the last
                    // block; anywhere else it fails.
                    if (isInFenceMode && index == numberOfBlocks - 1)
                    {
                        // LR-3644: we need to accept the config data even if it doesn't have a fence-end attribute.
                        Logger.Instance.Debug("Fenced data (probably DeviceLogix) did not end with a fence-end!");
                    }
                    else
                    {
                        return new Result("ended in the middle of a definition", string.Empty, Properties.Resources.BadConfigBlock_Message);
                    }
                }
                // Each block starts a fresh record, so the parser state never carries over into
                // the next block.
                block_section = DataBlockSection.Class;
            }
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Determines if the set has a piece of data with the ConfigId specified.
        /// </summary>
        /// <param name="configId">The ConfigId to search for.</param>
        /// <returns>True if present; False otherwise.</returns>
        public Boolean Contains(DpiConfigId configId)
        {
            // BinarySearch takes a comparison of the key with each item; a non-negative index
            // means a piece at that location exists.
            return (ConfigData.BinarySearch(item => configId.CompareTo(item.Location)) >= 0);
        }

        /// <summary>
        /// Gets the <see cref="DpiConfigDataPiece"/> for a given <see cref="DpiConfigId"/>.
        /// </summary>
        /// <param name="configId">The <see cref="DpiConfigId"/> to return data for.</param>
        /// <param name="dataPiece">The <see cref="DpiConfigDataPiece"/> where the data will be stored, if the function returns true. If the method returns false, the contents of <see cref="dataPiece"/> is undefined.</param>
        /// <returns></returns>
        public Boolean TryGetDataPiece(DpiConfigId configId, out DpiConfigDataPiece dataPiece)
        {
            dataPiece = null;
            // When several pieces share a location the search may land on any of them, so the loop
            // steps forward and the last matching piece is returned.
            var x = ConfigData.BinarySearch(item => configId.CompareTo(item.Location));
            if (x < 0)
            {
                return false;
            }
            DpiConfigId foundCid;
            do
            {
                x++;
                if (x >= ConfigData.Count)
                    break;
                foundCid = ConfigData[x].Location;

            } while (foundCid.Equals(configId));
            // Steps back from the first non-matching index, or from the end of the list, onto the
            // last match.
            x--;

            dataPiece = ConfigData[x];
            return true;
        }

        /// <summary>
        /// Gets the list of all <see cref="DpiConfigDataPiece"/> for a given <see cref="DpiConfigId"/>.
        /// </summary>
        /// <param name="configId">The <see cref="DpiConfigId"/> to return data for.</param>
        /// <returns></returns>
        public IEnumerable<DpiConfigDataPiece> GetAllDataPieces(DpiConfigId configId)
        {
            var x = ConfigData.BinarySearch(item => configId.CompareTo(item.Location));
            if (x < 0)
            {
                yield break;
            }
            // Walks back to the first of the equal pieces, then the next loop yields forward until
            // the location changes.
            while (x > 0)
            {
                if (!ConfigData[x - 1].Location.Equals(configId))
                {
                    break;
                }
                x--;
            }
            while (x < ConfigData.Count)
            {
                if (!ConfigData[x].Location.Equals(configId))
                {
                    yield break;
                }
                yield return ConfigData[x];
                x++;
            }
        }

        /// <summary>
        /// Gets the list of all normal (i.e., non-fenced) <see cref="DpiConfigDataPiece"/> for a given class number.
        /// </summary>
        /// <param name="classNumber">The number of the class to return data for.</param>
        /// <returns></returns>
        public IEnumerable<DpiConfigDataPiece> GetAllNormalData(byte classNumber)
        {
            var configId = new DpiConfigId(classNumber, 0, 0);
            var x = ConfigData.BinarySearch(item => configId.CompareTo(item.Location));
            // A miss gives the bitwise complement of the insertion point where (class, 0, 0) would
            // sit; from there the loop yields the run of pieces with this class number and stops
            // at the first piece of another class.
            if (x < 0)
            {
                x = ~x;
            }
            while (x < ConfigData.Count)
            {
                if (ConfigData[x].Location.ClassNumber == classNumber)
                {
                    yield return ConfigData[x];
                    x++;
                }
                else
                {
                    yield break;
                }
            }
        }


        /// <summary>
        /// Parses the blocks after the first two, which are taken as headers without being checked,
        /// and keeps each record's block and start offset. With fewer than three blocks the loop
        /// never runs and an empty list is returned as success.
        /// </summary>
        public static Response<List<DpiConfigDataPieceInBlock>> TryParseDataPlacement(DpiConfigBlockData data)
        {
            var ret = new List<DpiConfigDataPieceInBlock>();
            var res = TryParseConfigDataBlocks(data.Blocks, 2, data.Blocks.Count - 2, (id, startIndex, block, d) => ret.Add(new DpiConfigDataPieceInBlock(id, d, block, startIndex)));
            if (!res.IsSuccess())
            {
                return new Response<List<DpiConfigDataPieceInBlock>>(res);
            }
            return new Response<List<DpiConfigDataPieceInBlock>>(ret, DateTime.UtcNow);
        }
    }
}
